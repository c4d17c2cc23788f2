using System;
using System.Xml;
using System.Diagnostics;
using System.Globalization;


namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// Implements a bleach point attachment
	/// </summary>
	public class BleachPointAttachment : TaldeVel.DMAttachment
	{
		/// <summary>
		/// default culture info for serializing
		/// </summary>
		private static readonly CultureInfo DefaultCultureInfo = new CultureInfo("en-US", false);
		/// <summary>
		/// The bleach duration in units
		/// </summary>
		private uint m_Duration;
		/// <summary>
		/// The last unit index inside the attached bleach point
		/// </summary>
		private uint m_LastUnitIndex;
		/// <summary>
		/// The z position in micron
		/// </summary>
		private double m_ZPosition;
		/// <summary>
		/// indicator if the point is bleach / xy / xz type
		/// </summary>
		private bool m_IsXY = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public BleachPointAttachment(): base() {}

		public override string Name { get { return "BLEACH_POINT"; } }
		public override string Application { get { return "LAS AF"; } }

		public override bool InitializeFromXML(XmlElement AttachmentNode)
		{
			// The fields are reset first, so a failed parse leaves zeros and not values from an
			// earlier load.
			bool Result = true;
			// Set inital Values, these can be set after isntantiation of this structure
			m_Duration = 0;
			m_ZPosition = 0.0;
			m_LastUnitIndex  = 0;
			if (!VerifyAttachmentNode(AttachmentNode))
				return false;
			try
			{
				XmlElement xmlBounds = AttachmentNode;
				// A fixed en-US culture keeps the decimal separator the same as in ToXML, whatever
				// the machine's locale.
				m_Duration = uint.Parse(xmlBounds.GetAttribute("Duration"), DefaultCultureInfo);
				m_ZPosition = double.Parse(xmlBounds.GetAttribute("ZPosition"), DefaultCultureInfo);
				string tmpLastUnitIndex = xmlBounds.GetAttribute("LastUnitIndex");
				//IsXY: next FileFormat version, for older versions there this member must be left true
				string tmpIsXY = xmlBounds.GetAttribute("IsXY");
				m_IsXY = (tmpIsXY.Length == 0 || int.Parse(tmpIsXY, DefaultCultureInfo) != 0);
				// An empty LastUnitIndex attribute leaves the index at 0.
				if (tmpLastUnitIndex.Length > 0)
					m_LastUnitIndex = uint.Parse(tmpLastUnitIndex);
			}
			catch (Exception e)
			{
				// Any parse error is traced and reported through the return value; the fields
				// parsed before the error keep their values.
				SoftwarePatterns.DebugTracer bleachPointAtt = new SoftwarePatterns.DebugTracer();
				bleachPointAtt.Write(e);bleachPointAtt.Trace();
				Result = false;
			}
			return Result;
		}

		/// <summary>
		/// Writes the same four attributes that InitializeFromXML reads, with the same culture, so
		/// the values survive a round trip.
		/// </summary>
		public override XmlElement ToXML()
		{
			XmlElement tmp = (XmlElement)CreateAttachmentNode();
			tmp.SetAttribute("Duration", m_Duration.ToString(DefaultCultureInfo));
			tmp.SetAttribute("ZPosition", m_ZPosition.ToString(DefaultCultureInfo));
			tmp.SetAttribute("LastUnitIndex", LastUnitIndex.ToString(DefaultCultureInfo));
			// IsXY is stored as 1 or 0 because the reader parses it as an integer.
			tmp.SetAttribute("IsXY", (m_IsXY ? 1:0).ToString(DefaultCultureInfo));
			return tmp;
		}

		/// <summary>
		/// The Duration of the bleach
		/// </summary>
		public uint Duration
		{
			get
			{
				return m_Duration;
			}
			set
			{
				m_Duration = value;
			}
		}

		/// <summary>
		/// the Z position of the bleach
		/// </summary>
		public double ZPosition
		{
			get
			{
				return m_ZPosition;
			}
			set
			{
				m_ZPosition = value;
			}
		}

		/// <summary>
		/// the Last Unit Index of the bleach
		/// </summary>
		public uint LastUnitIndex
		{
			get
			{
				return m_LastUnitIndex;
			}
			set
			{
				m_LastUnitIndex = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets if the attachment has a z component (if true) i.e. is on a xy AF slice
		/// or not (if false)
		/// </summary>
		public bool IsXY
		{
			get
			{
				return m_IsXY;
			}
			set
			{
				m_IsXY = value;
			}
		}

	}
}
