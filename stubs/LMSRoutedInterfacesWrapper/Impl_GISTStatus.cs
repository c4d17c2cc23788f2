// Stands in for the GIST status of the maker's routed-interfaces library (outside code that cannot
// be had): the GIST calculation program keeps the state of its processing in the values of its
// subject element in the data container; this class reads them (a value not set reads as 0).
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using TaldeVel;

namespace LMSRoutedInterfacesWrapper
{
	/// <summary>
	/// The state of the GIST processing, as its subject element holds it.
	/// </summary>
	public class Impl_GISTStatus
	{
		#region Fields

		private Dictionary<string, string> m_Values = new Dictionary<string, string>();

		#endregion Fields

		#region Construction

		/// <summary>
		/// Reads the values of the subject element.
		/// </summary>
		public Impl_GISTStatus(DMSubject Subject)
		{
			XmlDocument Document = new XmlDocument();
			Document.LoadXml(Subject.GetXMLAsString());
			// The element's own values, not those inside its attachments.
			foreach (XmlElement Value in Document.DocumentElement.SelectNodes("*/Value"))
			{
				m_Values[Value.GetAttribute("Key")] = Value.GetAttribute("Data");
			}
		}

		#endregion Construction

		#region Properties

		/// <summary>
		/// The image being processed.
		/// </summary>
		public uint ImageID
		{
			get { return uint.Parse(GetValue("ImageID"), CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The event list the events are written into.
		/// </summary>
		public uint EventListID
		{
			get { return uint.Parse(GetValue("EventListID"), CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The last frame whose events are detected.
		/// </summary>
		public ulong LastFrameProcessed
		{
			get { return ulong.Parse(GetValue("LastFrameProcessed"), CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The high resolution image drawn from the events.
		/// </summary>
		public uint HighresImageID
		{
			get { return uint.Parse(GetValue("HighresImageID"), CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The average cross correlation of the processed frames.
		/// </summary>
		public double AverageCrossCorrelation
		{
			get { return double.Parse(GetValue("AverageCrossCorrelation"), CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The average auto correlation of the processed frames.
		/// </summary>
		public double AverageAutoCorrelation
		{
			get { return double.Parse(GetValue("AverageAutoCorrelation"), CultureInfo.InvariantCulture); }
		}

		#endregion Properties

		#region Private methods

		/// <summary>
		/// The value stored under the key, "0" when there is none.
		/// </summary>
		private string GetValue(string Key)
		{
			string Value;
			return m_Values.TryGetValue(Key, out Value) ? Value : "0";
		}

		#endregion Private methods
	}
}
