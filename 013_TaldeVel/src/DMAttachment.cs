using System.Xml;

namespace TaldeVel
{
	/// <summary>
	/// Describes an attachment of a data container object.
	/// </summary>
	public abstract class DMAttachment
	{
    /// <summary>
    /// Gets the name of the attachment
    /// </summary>
    public abstract string Name
    {
      get;
    }

    /// <summary>
    /// Gets the application name of the attachment
    /// </summary>
    public abstract string Application
    {
      get;
    }

    /// <summary>
    /// Returns an attachment node containing all the data
    /// </summary>
    public abstract XmlElement ToXML();

    /// <summary>
    /// Initializes the attachment from an attachment node
    /// </summary>
    /// <param name="AttachmentNode">The node from which the attachment will be initialized</param>
    public abstract bool InitializeFromXML(XmlElement AttachmentNode);

    /// <summary>
    /// A new "Attachment" element, in a document of its own, carrying this attachment's Name and
    /// Application.
    /// </summary>
    protected XmlElement CreateAttachmentNode()
    {
      XmlDocument doc = new XmlDocument();
      XmlElement node = doc.CreateElement("Attachment");
      node.SetAttribute("Name", Name);
      node.SetAttribute("Application", Application);
      doc.AppendChild(node);
      return node;
    }

    /// <summary>
    /// True when AttachmentNode is an "Attachment" element of this attachment's Name and
    /// Application, so that its data may be read.
    /// </summary>
    protected bool VerifyAttachmentNode(XmlElement AttachmentNode)
    {
      return AttachmentNode != null
        && AttachmentNode.Name == "Attachment"
        && AttachmentNode.GetAttribute("Name") == Name
        && AttachmentNode.GetAttribute("Application") == Application;
    }

	}

}
