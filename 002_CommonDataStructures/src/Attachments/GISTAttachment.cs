using System;
using System.Xml;
using System.Globalization;


namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// The camera gain factor a GIST image was acquired with.
	/// </summary>
	public class GISTAttachment : TaldeVel.DMAttachment
	{
		/// <summary>
		/// default culture info for serializing
		/// </summary>
		private static readonly CultureInfo DefaultCultureInfo = new CultureInfo("en-US", false);
		/// <summary>
		/// The gain factor of the camera
		/// </summary>
		public double GISTGainFactor;

		/// <summary>
		/// Constructor
		/// </summary>
		public GISTAttachment(): base() {}

		public override string Name { get { return "GIST"; } }
		public override string Application { get { return "LAS AF"; } }

		public override bool InitializeFromXML(XmlElement AttachmentNode)
		{
			if (!VerifyAttachmentNode(AttachmentNode))
				return false;
			try
			{
				GISTGainFactor = double.Parse(AttachmentNode.GetAttribute("GISTGainFactor"), DefaultCultureInfo);
			}
			catch (Exception e)
			{
				SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
				tracer.Write(e);tracer.Trace();
				return false;
			}
			return true;
		}

		public override XmlElement ToXML()
		{
			XmlElement tmp = (XmlElement)CreateAttachmentNode();
			tmp.SetAttribute("GISTGainFactor", GISTGainFactor.ToString("R", DefaultCultureInfo));
			return tmp;
		}
	}
}
