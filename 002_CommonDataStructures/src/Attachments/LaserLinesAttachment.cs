using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using SoftwarePatterns;

namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// Which laser lines (by wavelength in nm) are switched on for a ROI. The derived classes store
	/// the same data under the name of their AOTF or AOBS.
	/// </summary>
	public abstract class LaserLinesAttachment : TaldeVel.DMAttachment
	{
		private static readonly CultureInfo DefaultCultureInfo = new CultureInfo("en-US", false);
		/// <summary>
		/// Wavelength (ushort) to on/off (bool), kept sorted by wavelength.
		/// </summary>
		private SortedList m_LaserLines = new SortedList();

		public LaserLinesAttachment()
		{
		}

		public override string Application
		{
			get { return "LAS AF"; }
		}

		/// <summary>
		/// Whether the line is on; a wavelength not in the list is off. Setting adds the line.
		/// </summary>
		public bool this[ushort WaveLength]
		{
			get
			{
				if (!m_LaserLines.Contains(WaveLength))
					return false;
				return (bool)m_LaserLines[WaveLength];
			}
			set { m_LaserLines[WaveLength] = value; }
		}

		public bool Contains(ushort WaveLength)
		{
			return m_LaserLines.Contains(WaveLength);
		}

		public void Remove(ushort WaveLength)
		{
			m_LaserLines.Remove(WaveLength);
		}

		/// <summary>
		/// The wavelengths in the list, ascending; a copy, so lines may be removed while it is
		/// walked.
		/// </summary>
		public ushort[] WavelengthList
		{
			get
			{
				ushort[] list = new ushort[m_LaserLines.Count];
				m_LaserLines.Keys.CopyTo(list, 0);
				return list;
			}
		}

		/// <summary>
		/// Replaces the lines with those of the node; false when the node is not this attachment
		/// or a line cannot be read.
		/// </summary>
		public override bool InitializeFromXML(XmlElement AttachmentNode)
		{
			m_LaserLines.Clear();
			if (!VerifyAttachmentNode(AttachmentNode))
				return false;
			try
			{
				foreach (XmlNode node in AttachmentNode.ChildNodes)
				{
					XmlElement line = node as XmlElement;
					if (line != null && line.Name == "LaserLine")
					{
						ushort waveLength = ushort.Parse(line.GetAttribute("WaveLength"), DefaultCultureInfo);
						m_LaserLines[waveLength] = int.Parse(line.GetAttribute("Active"), DefaultCultureInfo) != 0;
					}
				}
			}
			catch (Exception e)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(e);
				Tracer.Trace();
				return false;
			}
			return true;
		}

		public override XmlElement ToXML()
		{
			XmlElement Node = CreateAttachmentNode();
			foreach (DictionaryEntry entry in m_LaserLines)
			{
				XmlElement line = Node.OwnerDocument.CreateElement("LaserLine");
				line.SetAttribute("WaveLength", ((ushort)entry.Key).ToString(DefaultCultureInfo));
				line.SetAttribute("Active", ((bool)entry.Value ? 1 : 0).ToString(DefaultCultureInfo));
				Node.AppendChild(line);
			}
			return Node;
		}
	}
}
