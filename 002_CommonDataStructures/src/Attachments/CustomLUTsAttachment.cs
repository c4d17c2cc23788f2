using TaldeVel;
using System.Xml;

namespace CommonDataStructures.Attachments
{
	public class CustomLUTsAttachment : TaldeVel.DMAttachment
	{
		System.Collections.ArrayList m_LUTs = new System.Collections.ArrayList();
		public CustomLUTsAttachment()
		{
		}

		#region Implementation of DMAttachment

		public override string Name
		{
			get { return "CustomLUTs"; }
		}

		public override string Application
		{
			get { return "LAS AF"; }
		}

		/// <summary>
		/// Returns true when the LUTs were read; errors while reading are swallowed and
		/// keep the LUTs loaded before the failure.
		/// </summary>
		public override bool InitializeFromXML(XmlElement AttachmentNode)
		{
			bool ret = false;
			// check if this is a correct attachment node, and not just some random node
			if (VerifyAttachmentNode(AttachmentNode))
			{

				try
				{
					// Casting every child to XmlElement throws on comments or text nodes, ending
					// the load there.
					foreach (XmlElement singleLUT in AttachmentNode.ChildNodes)
					{
						if (singleLUT.Name == "LUT")
						{
							// Entries are appended, so reading twice without clearing duplicates
							// them.
							m_LUTs.Add(
								new CommonDataStructures.LUTs.LUT(singleLUT));
						}
					}
					ret = true;
				}
				catch
				{
				}
			}
				
			return ret;
		}

		public override XmlElement ToXML()
		{
			XmlElement ret = CreateAttachmentNode();
			XmlDocument doc = ret.OwnerDocument;

			foreach(CommonDataStructures.LUTs.LUT lut in m_LUTs)
			{
				// Each LUT node is imported because it may belong to another document.
				ret.AppendChild(doc.ImportNode(lut.ToXML(),true));
			}
			return ret;
		}

		#endregion

		public System.Collections.ArrayList LUTs
		{
			get { return m_LUTs; }
		}


	}
}
