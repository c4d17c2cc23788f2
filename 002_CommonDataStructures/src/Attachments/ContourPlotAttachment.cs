using System;
using System.Xml;
using System.Globalization;


namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// The measured grid behind a contour plot image: the excitation and emission wavelengths (nm)
	/// and one intensity per pair.
	/// </summary>
	public class ContourPlotAttachment : TaldeVel.DMAttachment
	{
		/// <summary>
		/// default culture info for serializing
		/// </summary>
		private static readonly CultureInfo DefaultCultureInfo = new CultureInfo("en-US", false);
		/// <summary>
		/// The excitation wavelengths in nm, rising
		/// </summary>
		public int[] m_Excitation = new int[0];
		/// <summary>
		/// The emission wavelengths in nm, rising
		/// </summary>
		public int[] m_Emission = new int[0];
		/// <summary>
		/// The intensity of excitation ex and emission em at em + ex * m_Emission.Length;
		/// uint.MaxValue where nothing was measured
		/// </summary>
		public uint[] m_Values = new uint[0];

		/// <summary>
		/// Constructor
		/// </summary>
		public ContourPlotAttachment(): base() {}

		public override string Name { get { return "CONTOUR_PLOT"; } }
		public override string Application { get { return "LAS AF"; } }

		public override bool InitializeFromXML(XmlElement AttachmentNode)
		{
			if (!VerifyAttachmentNode(AttachmentNode))
				return false;
			try
			{
				int[] excitation = Array.ConvertAll(Split(AttachmentNode.GetAttribute("Excitation")), s => int.Parse(s, DefaultCultureInfo));
				int[] emission = Array.ConvertAll(Split(AttachmentNode.GetAttribute("Emission")), s => int.Parse(s, DefaultCultureInfo));
				uint[] values = Array.ConvertAll(Split(AttachmentNode.GetAttribute("Values")), s => uint.Parse(s, DefaultCultureInfo));
				if (values.Length != excitation.Length * emission.Length)
					return false;
				m_Excitation = excitation;
				m_Emission = emission;
				m_Values = values;
			}
			catch (Exception e)
			{
				SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
				tracer.Write(e);tracer.Trace();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the three lists as space separated numbers.
		/// </summary>
		public override XmlElement ToXML()
		{
			XmlElement tmp = (XmlElement)CreateAttachmentNode();
			tmp.SetAttribute("Excitation", string.Join(" ", Array.ConvertAll(m_Excitation, v => v.ToString(DefaultCultureInfo))));
			tmp.SetAttribute("Emission", string.Join(" ", Array.ConvertAll(m_Emission, v => v.ToString(DefaultCultureInfo))));
			tmp.SetAttribute("Values", string.Join(" ", Array.ConvertAll(m_Values, v => v.ToString(DefaultCultureInfo))));
			return tmp;
		}

		private static string[] Split(string List)
		{
			return List.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
