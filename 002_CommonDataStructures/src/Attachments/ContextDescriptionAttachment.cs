namespace CommonDataStructures.Attachments
{
	using System;
	using System.Xml;

	using TaldeVel;
	using SoftwarePatterns;

	/// <summary>
	/// A named XML attachment carrying three free-text attributes: System, Context and Content.
	/// </summary>
	public class ContextDescriptionAttachment : DMAttachment
	{

		private string m_System = "";
		private string m_Context = "";
		private string m_Content = "";

		public ContextDescriptionAttachment() 
		{
		}

		/// <summary> Getter for the type of the attachment.
		/// Each DMAttachment object has a Name, which is represented
		/// by this property. In addition, all DMAttachments belong to an application, which is 
		/// also defined in a property of this object.
		/// </summary>
		/// <returns>  A string that includes the attachment type
		/// </returns>
		public override string Name
		{
			get
			{
				return "ContextDescription";
			}
		}

		public override string Application
		{
			get
			{
				return "LAS AF";
			}
		}


		/// <summary>
		/// The fields are cleared before the node is checked, so a rejected or failed load leaves
		/// all three as empty strings rather than values from an earlier load.
		/// </summary>
		public override bool InitializeFromXML(XmlElement AttachmentNode)
		{
			bool bRslt = true;
			m_System = "";
			m_Context = "";
			m_Content = "";
			if (!VerifyAttachmentNode(AttachmentNode))
			{
				return false;
			}

			try
			{
				// XmlElement.GetAttribute returns an empty string for a missing attribute, so an
				// absent attribute loads as "" and does not fail.
				m_System = AttachmentNode.GetAttribute("System");
				m_Context  = AttachmentNode.GetAttribute("Context");
				m_Content  = AttachmentNode.GetAttribute("Content");

			}
			catch (Exception ex)
			{
				DebugTracer newTracer = new DebugTracer();
				newTracer.Write(ex);
				newTracer.Trace();
				// Any exception while reading is traced and reported as false; the fields read
				// before it keep their values.
				bRslt  = false;
			}

			return bRslt;
		}

		/// <summary>
		/// The attribute names must match the ones read in InitializeFromXML, or a saved attachment
		/// will not load back.
		/// </summary>
		public override XmlElement ToXML()
		{
			XmlElement rloNode = CreateAttachmentNode();
			rloNode.SetAttribute("System" , m_System);
			rloNode.SetAttribute("Context" , m_Context);
			rloNode.SetAttribute("Content" , m_Content);
			
			return rloNode;
		}

		public string System
		{
			get	{ return m_System;}
			set	{ m_System  = value;}
		}
		public string Context
		{
			get	{ return m_Context;}
			set	{ m_Context  = value;}
		}
		public string Content
		{
			get	{ return m_Content;}
			set	{ m_Content  = value;}
		}

	}
}
