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


	}

}
