using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using TaldeVel;

namespace CommonDataStructures
{
	/// <summary>
	/// Reads what an image's XML says about the hardware it was recorded with: the scanner and
	/// filter setting records (objective, data source, channel names) and the confocal setting
	/// definitions (detector bands, sequential settings). Values that are not recorded read as 0
	/// or "".
	/// </summary>
	public class XMLAnalysator_HardwareSettings
	{
		#region WaveLengthData
		/// <summary>
		/// A band of wavelengths in nm; a single wavelength has Begin equal to End.
		/// </summary>
		public class WaveLengthData
		{
			private double m_Begin = 0;
			private double m_End = 0;

			public WaveLengthData()
			{
			}

			public WaveLengthData(double Begin, double End)
			{
				m_Begin = Math.Min(Begin, End);
				m_End = Math.Max(Begin, End);
			}

			public double AverageWaveLenth()
			{
				return (m_Begin + m_End) / 2;
			}

			/// <summary>
			/// Replaces the band by the single wavelength the user gave.
			/// </summary>
			public void OverwriteWaveLengthWithUserValue(ushort WaveLength)
			{
				m_Begin = m_End = WaveLength;
			}

			/// <summary>
			/// True when the middles of the two bands are at most Tolerance nm apart.
			/// </summary>
			public bool IsInToleranceLimit(WaveLengthData Other, double Tolerance)
			{
				return Math.Abs(AverageWaveLenth() - Other.AverageWaveLenth()) <= Tolerance;
			}

			public override string ToString()
			{
				if (m_Begin == m_End)
					return Math.Round(m_Begin).ToString(CultureInfo.InvariantCulture) + " nm";
				return Math.Round(m_Begin).ToString(CultureInfo.InvariantCulture) + " nm - "
					+ Math.Round(m_End).ToString(CultureInfo.InvariantCulture) + " nm";
			}
		}
		#endregion

		#region Fields
		private static readonly CultureInfo Culture = new CultureInfo("en-US", false);
		private XmlDocument m_Document = new XmlDocument();
		private XMLAnalysator_HWSetting m_Setting = new XMLAnalysator_HWSetting();
		#endregion

		#region Constructor
		/// <summary>
		/// Reads the XML of Image; a null image has no settings.
		/// </summary>
		public XMLAnalysator_HardwareSettings(DMImage Image)
		{
			if (Image == null)
				return;
			m_Document.LoadXml(Image.GetXMLAsString());
			XmlElement settingNode = m_Document.SelectSingleNode("//*[ScannerSetting or FilterSetting]") as XmlElement;
			if (settingNode != null)
			{
				m_Setting.Analyse(settingNode);
			}
		}
		#endregion

		#region Public
		/// <summary>
		/// The scanner and filter setting records.
		/// </summary>
		public XMLAnalysator_HWSetting Setting
		{
			get { return m_Setting; }
		}

		public double GetObjectiveNumAperture()
		{
			return ParseDouble(GetFilterValue("NumericalAperture"));
		}

		public double GetObjectiveRefractiveIndex()
		{
			return ParseDouble(GetFilterValue("RefractionIndex"));
		}

		public string GetObjectiveName()
		{
			return GetFilterValue("ObjectiveName");
		}

		/// <summary>
		/// The magnification an objective name states before its "x", e.g. 63 for
		/// "HCX PL APO 63x/1.40 OIL"; 0 when the name states none.
		/// </summary>
		public double GetObjectiveMagnification(string ObjectiveName)
		{
			if (ObjectiveName == null)
				return 0;
			string[] words = ObjectiveName.Split(' ', '/');
			foreach (string word in words)
			{
				int x = word.IndexOfAny(new char[] { 'x', 'X' });
				double magnification;
				if (x > 0 && double.TryParse(word.Substring(0, x), NumberStyles.Float, Culture, out magnification))
					return magnification;
			}
			return 0;
		}

		/// <summary>
		/// The dye the user chose for a channel (zero-based).
		/// </summary>
		public string GetFluoChromeName(ushort Channel)
		{
			return GetScannerValue("sWFC" + Channel.ToString() + "FluoChromeName");
		}

		/// <summary>
		/// The name the user gave a channel (zero-based).
		/// </summary>
		public string GetUserDefName(ushort Channel)
		{
			return GetScannerValue("sWFC" + Channel.ToString() + "UserDefName");
		}

		/// <summary>
		/// The recording system as the data source record states it; without that record, a
		/// widefield system when no scan speed is recorded, else a confocal one.
		/// </summary>
		public EGUISystemType GetSystemType()
		{
			ArrayList list = m_Setting.ScannerSetting.Find("eDataSource");
			if (list.Count != 0)
			{
				return (EGUISystemType)int.Parse(((ScannerSettingRecord)list[0]).Variant, Culture);
			}
			foreach (FilterSettingRecord rec in m_Setting.FilterSetting.Find("Attribute", "Speed"))
			{
				if (rec.ClassName == "CScanCtrlUnit")
					return EGUISystemType.eConfocal;
			}
			return EGUISystemType.eWidefield;
		}

		/// <summary>
		/// True when the image was recorded with more than one (sequential) confocal setting.
		/// </summary>
		public bool GetIsSequential()
		{
			return m_Document.SelectNodes("//ATLConfocalSettingDefinition").Count > 1;
		}

		/// <summary>
		/// The band recorded in a channel (zero-based): the spectral band of the channel's
		/// detector, the active detectors of all settings taken in order. Empty (0 nm) when the
		/// image has no such detector.
		/// </summary>
		public WaveLengthData GetEmmissionWavelengths(ushort Channel)
		{
			int active = 0;
			foreach (XmlElement setting in m_Document.SelectNodes("//ATLConfocalSettingDefinition"))
			{
				XmlElement detectors = setting["DetectorList"];
				XmlElement spectro = setting["Spectro"];
				if (detectors == null)
					continue;
				foreach (XmlNode node in detectors.ChildNodes)
				{
					XmlElement detector = node as XmlElement;
					if (detector == null || int.Parse(detector.GetAttribute("IsActive"), Culture) == 0)
						continue;
					if (active++ != Channel)
						continue;
					if (spectro != null)
					{
						foreach (XmlNode bandNode in spectro.ChildNodes)
						{
							XmlElement band = bandNode as XmlElement;
							if (band != null && band.GetAttribute("Channel") == detector.GetAttribute("Channel"))
							{
								return new WaveLengthData(double.Parse(band.GetAttribute("LeftWorld"), Culture),
									double.Parse(band.GetAttribute("RightWorld"), Culture));
							}
						}
					}
					return new WaveLengthData();
				}
			}
			return new WaveLengthData();
		}
		#endregion

		#region Private
		private string GetFilterValue(string Attribute)
		{
			ArrayList list = m_Setting.FilterSetting.Find("Attribute", Attribute);
			return list.Count == 0 ? "" : ((FilterSettingRecord)list[0]).Variant;
		}

		private string GetScannerValue(string Identifier)
		{
			ArrayList list = m_Setting.ScannerSetting.Find(Identifier);
			return list.Count == 0 ? "" : ((ScannerSettingRecord)list[0]).Variant;
		}

		private static double ParseDouble(string Value)
		{
			double result;
			if (!double.TryParse(Value, NumberStyles.Float, Culture, out result))
				return 0;
			return result;
		}
		#endregion
	}
}
